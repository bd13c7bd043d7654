var banner = "img/banner.png";
